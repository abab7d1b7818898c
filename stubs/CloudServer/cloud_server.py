#!/usr/bin/env python3
# Stands in for the cloud storage services the TORTALIX cloud locations talk to: Backblaze B2,
# Dropbox (API v1 and v2), Microsoft Graph (OneDrive) and Google Drive v3, plus a plain sign-in
# service that hands back tokens without asking anything. Files are kept in a local folder, one
# subfolder per service. Standard library only.
#
#   python3 cloud_server.py [--port 8790] [--data DIR] [--quota BYTES]
#
# Point the clients at it with the settings TORTALIX_B2_URL, TORTALIX_DROPBOX_URL,
# TORTALIX_MSGRAPH_URL and TORTALIX_GOOGLE_URL = http://127.0.0.1:<port>.
import argparse
import base64
import email.utils
import gzip
import hashlib
import json
import os
import re
import secrets
import shutil
import threading
import time
import urllib.parse
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ARGS = None
TOKENS = set()            # access tokens issued by the sign-in stand-in
LOCK = threading.Lock()
UPLOADS = {}              # resumable / large-file uploads in progress: id -> dict


def new_token(prefix):
    token = prefix + secrets.token_urlsafe(24)
    with LOCK:
        TOKENS.add(token)
    return token


def root(service, *parts):
    path = os.path.join(ARGS.data, service, *parts)
    return path


def safe_join(base, rel):
    rel = rel.replace('\\', '/').strip('/')
    full = os.path.normpath(os.path.join(base, rel)) if rel else base
    if not (full == base or full.startswith(base + os.sep)):
        raise ApiError(400, {'error': 'bad path'})
    return full


def used_bytes(base):
    total = 0
    for dirpath, _, files in os.walk(base):
        for f in files:
            total += os.path.getsize(os.path.join(dirpath, f))
    return total


def iso(ts):
    return datetime.fromtimestamp(ts, timezone.utc).strftime('%Y-%m-%dT%H:%M:%SZ')


def b64id(text):
    return base64.urlsafe_b64encode(text.encode('utf-8')).decode('ascii').rstrip('=') or 'root'


def unb64id(ident):
    if ident == 'root':
        return ''
    return base64.urlsafe_b64decode(ident + '=' * (-len(ident) % 4)).decode('utf-8')


class ApiError(Exception):
    def __init__(self, status, body):
        super().__init__(status)
        self.status = status
        self.body = body


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def log_message(self, fmt, *args):
        if ARGS.verbose:
            super().log_message(fmt, *args)

    # ---- plumbing -------------------------------------------------------------------------
    def body(self):
        if getattr(self, '_body', None) is None:
            if 'chunked' in self.headers.get('Transfer-Encoding', '').lower():
                data = b''
                while True:
                    size = int(self.rfile.readline().strip().split(b';')[0], 16)
                    if size == 0:
                        self.rfile.readline()
                        break
                    data += self.rfile.read(size)
                    self.rfile.readline()
                self._body = data
            else:
                self._body = self.rfile.read(int(self.headers.get('Content-Length') or 0))
            if self.headers.get('Content-Encoding', '').lower() == 'gzip':
                self._body = gzip.decompress(self._body)
        return self._body

    def json_body(self):
        data = self.body()
        return json.loads(data.decode('utf-8')) if data.strip() else {}

    def form(self):
        return {k: v[0] for k, v in urllib.parse.parse_qs(self.body().decode('utf-8')).items()}

    def send(self, status, body=b'', ctype='application/json', headers=None):
        if isinstance(body, (dict, list)):
            body = json.dumps(body).encode('utf-8')
        elif isinstance(body, str):
            body = body.encode('utf-8')
        self.send_response(status)
        if status != 204:
            self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        for k, v in (headers or {}).items():
            self.send_header(k, v)
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(body)

    def bearer(self, error_body):
        auth = self.headers.get('Authorization', '')
        token = auth[7:] if auth.lower().startswith('bearer ') else auth
        if token not in TOKENS:
            raise ApiError(401, error_body)

    def base_url(self):
        return 'http://' + self.headers.get('Host', '127.0.0.1:%d' % ARGS.port)

    def handle_any(self):
        self._body = None
        url = urllib.parse.urlsplit(self.path)
        self.route = urllib.parse.unquote(url.path)
        self.raw_route = url.path
        self.query = {k: v[0] for k, v in urllib.parse.parse_qs(url.query, keep_blank_values=True).items()}
        try:
            for prefix, fn in ROUTES:
                if self.route.startswith(prefix):
                    return fn(self)
            raise ApiError(404, {'error': 'unknown route ' + self.route})
        except ApiError as e:
            if self.command in ('POST', 'PUT', 'PATCH'):
                self.body()
            self.send(e.status, e.body)
        except (FileNotFoundError, NotADirectoryError):
            self.send(404, {'error': 'not found'})
        except Exception as e:
            self.send(500, {'error': 'stand-in failure: %r' % e})

    do_GET = do_POST = do_PUT = do_PATCH = do_DELETE = do_HEAD = handle_any


# ---- sign-in stand-in (all services) --------------------------------------------------------
def signin_authorize(h):
    """Signs the user in without asking: redirects straight back with a code (or an error when
    no redirect address was given)."""
    redirect = h.query.get('redirect_uri')
    if not redirect:
        raise ApiError(400, {'error': 'invalid_request', 'error_description': 'redirect_uri missing'})
    code = secrets.token_urlsafe(16)
    params = {'code': code}
    if 'state' in h.query:
        params['state'] = h.query['state']
    sep = '&' if '?' in redirect else '?'
    h.send(302, '', 'text/plain', {'Location': redirect + sep + urllib.parse.urlencode(params)})


def signin_token(h):
    form = h.form()
    grant = form.get('grant_type')
    if grant == 'authorization_code' and form.get('code'):
        refresh = 'rt-' + secrets.token_urlsafe(24)
    elif grant == 'refresh_token' and form.get('refresh_token'):
        refresh = form['refresh_token']
    else:
        raise ApiError(400, {'error': 'invalid_grant', 'error_description': 'no code or refresh token'})
    h.send(200, {'access_token': new_token('at-'), 'token_type': 'Bearer', 'expires_in': 14400,
                 'refresh_token': refresh, 'scope': form.get('scope', ''),
                 'uid': '1001', 'account_id': 'dbid:standin-account'})


# ---- Backblaze B2 -------------------------------------------------------------------------
B2_LARGE_MIN = 5000000


def b2_err(status, code, message):
    return ApiError(status, {'status': status, 'code': code, 'message': message})


def b2_bucket_dir(bucket_id):
    path = root('b2', unb64id(bucket_id))
    if not bucket_id or not os.path.isdir(path):
        raise b2_err(400, 'bad_request', 'Invalid bucketId: ' + bucket_id)
    return path


def b2_file_json(bucket_dir, name):
    full = safe_join(bucket_dir, name)
    st = os.stat(full)
    return {'fileName': name, 'fileId': b64id(os.path.basename(bucket_dir) + '/' + name), 'action': 'upload',
            'size': st.st_size, 'uploadTimestamp': int(st.st_ctime * 1000), 'contentType': 'b2/x-auto',
            'fileInfo': {'src_last_modified_millis': str(int(st.st_mtime * 1000))}}


def b2_store(bucket_dir, name, data, sha1, modified):
    if sha1 and sha1 != 'do_not_verify' and hashlib.sha1(data).hexdigest() != sha1:
        raise b2_err(400, 'bad_request', 'Sha1 did not match data received')
    full = safe_join(bucket_dir, name)
    os.makedirs(os.path.dirname(full), exist_ok=True)
    with open(full, 'wb') as f:
        f.write(data)
    if modified:
        os.utime(full, (time.time(), int(modified) / 1000.0))
    return b2_file_json(bucket_dir, name)


def b2(h):
    cmd = h.route[len('/b2api/v1/'):]
    if cmd == 'b2_authorize_account':
        auth = h.headers.get('Authorization', '')
        try:
            account, key = base64.b64decode(auth[6:]).decode('utf-8').split(':', 1)
        except Exception:
            raise b2_err(401, 'bad_auth_token', 'Authorization header missing')
        if not account or key != ARGS.b2_key:
            raise b2_err(401, 'unauthorized', 'invalid application key')
        base = h.base_url()
        return h.send(200, {'accountId': account, 'apiUrl': base, 'downloadUrl': base,
                            'authorizationToken': new_token('b2-'), 'minimumPartSize': B2_LARGE_MIN})
    h.bearer({'status': 401, 'code': 'bad_auth_token', 'message': 'Invalid authorization token'})
    if cmd.startswith('b2_upload_file/'):
        bucket_dir = b2_bucket_dir(cmd.split('/', 1)[1])
        name = urllib.parse.unquote(h.headers['X-Bz-File-Name'])
        return h.send(200, b2_store(bucket_dir, name, h.body(), h.headers.get('X-Bz-Content-Sha1'),
                                    h.headers.get('X-Bz-Info-src_last_modified_millis')))
    if cmd.startswith('b2_upload_part/'):
        up = UPLOADS.get(cmd.split('/', 1)[1])
        if up is None:
            raise b2_err(400, 'bad_request', 'no such large file')
        data = h.body()
        if hashlib.sha1(data).hexdigest() != h.headers.get('X-Bz-Content-Sha1'):
            raise b2_err(400, 'bad_request', 'Sha1 did not match data received')
        up['parts'][int(h.headers['X-Bz-Part-Number'])] = data
        return h.send(200, {'fileId': up['id'], 'partNumber': int(h.headers['X-Bz-Part-Number']),
                            'contentLength': len(data), 'contentSha1': hashlib.sha1(data).hexdigest()})
    p = h.json_body()
    if cmd == 'b2_list_buckets':
        os.makedirs(root('b2'), exist_ok=True)
        return h.send(200, {'buckets': [{'accountId': p.get('accountId'), 'bucketId': b64id(n), 'bucketName': n,
                                         'bucketType': 'allPrivate'} for n in sorted(os.listdir(root('b2')))]})
    if cmd in ('b2_list_file_names', 'b2_list_file_versions'):
        bucket_dir = b2_bucket_dir(p['bucketId'])
        prefix = p.get('prefix', '')
        delim = p.get('delimiter')
        start = p.get('startFileName') or (unb64id(p['startFileId']).split('/', 1)[1] if p.get('startFileId') else '')
        names = []
        for dirpath, dirs, files in os.walk(bucket_dir):
            for f in files:
                names.append(os.path.relpath(os.path.join(dirpath, f), bucket_dir).replace(os.sep, '/'))
        entries, seen = [], set()
        for name in sorted(names):
            if not name.startswith(prefix) or name < start:
                continue
            rest = name[len(prefix):]
            if delim and delim in rest:
                folder = prefix + rest.split(delim, 1)[0] + delim
                if folder not in seen:
                    seen.add(folder)
                    entries.append({'fileName': folder, 'action': 'folder', 'fileId': None, 'size': 0,
                                    'uploadTimestamp': 0, 'fileInfo': {}})
                continue
            entries.append(b2_file_json(bucket_dir, name))
        count = int(p.get('maxFileCount', 100))
        page, rest = entries[:count], entries[count:]
        reply = {'files': page, 'nextFileName': rest[0]['fileName'] if rest else None}
        if cmd == 'b2_list_file_versions':
            reply['nextFileId'] = rest[0]['fileId'] if rest and rest[0]['fileId'] else None
        return h.send(200, reply)
    if cmd == 'b2_get_upload_url':
        b2_bucket_dir(p['bucketId'])
        return h.send(200, {'bucketId': p['bucketId'], 'uploadUrl': h.base_url() + '/b2api/v1/b2_upload_file/' + p['bucketId'],
                            'authorizationToken': new_token('b2u-')})
    if cmd == 'b2_delete_file_version':
        if not p.get('fileId'):
            raise b2_err(400, 'bad_request', 'fileId missing')
        bucket, name = unb64id(p['fileId']).split('/', 1)
        full = safe_join(root('b2', bucket), name)
        if not os.path.isfile(full):
            raise b2_err(400, 'file_not_present', 'File not present: ' + name)
        os.remove(full)
        return h.send(200, {'fileId': p['fileId'], 'fileName': name})
    if cmd == 'b2_get_download_authorization':
        b2_bucket_dir(p['bucketId'])
        return h.send(200, {'bucketId': p['bucketId'], 'fileNamePrefix': p.get('fileNamePrefix', ''),
                            'authorizationToken': new_token('b2d-')})
    if cmd == 'b2_start_large_file':
        b2_bucket_dir(p['bucketId'])
        up_id = secrets.token_hex(12)
        UPLOADS[up_id] = {'id': up_id, 'bucketId': p['bucketId'], 'fileName': urllib.parse.unquote(p['fileName']),
                          'fileInfo': p.get('fileInfo', {}), 'parts': {}}
        return h.send(200, {'fileId': up_id, 'fileName': p['fileName'], 'bucketId': p['bucketId']})
    if cmd == 'b2_get_upload_part_url':
        if p['fileId'] not in UPLOADS:
            raise b2_err(400, 'bad_request', 'no such large file')
        return h.send(200, {'fileId': p['fileId'], 'uploadUrl': h.base_url() + '/b2api/v1/b2_upload_part/' + p['fileId'],
                            'authorizationToken': new_token('b2p-')})
    if cmd == 'b2_finish_large_file':
        up = UPLOADS.pop(p['fileId'], None)
        if up is None:
            raise b2_err(400, 'bad_request', 'no such large file')
        parts = [up['parts'][n] for n in sorted(up['parts'])]
        if [hashlib.sha1(d).hexdigest() for d in parts] != list(p['partSha1Array']):
            raise b2_err(400, 'bad_request', 'part sha1 array does not match')
        return h.send(200, b2_store(b2_bucket_dir(up['bucketId']), up['fileName'], b''.join(parts), None,
                                    up['fileInfo'].get('src_last_modified_millis')))
    if cmd == 'b2_cancel_large_file':
        UPLOADS.pop(p['fileId'], None)
        return h.send(200, {'fileId': p['fileId']})
    raise b2_err(404, 'not_found', 'unknown command ' + cmd)


def b2_download(h):
    h.bearer({'status': 401, 'code': 'bad_auth_token', 'message': 'Invalid authorization token'})
    bucket, name = h.route[len('/file/'):].split('/', 1)
    full = safe_join(root('b2', bucket), name)
    if not os.path.isfile(full):
        raise b2_err(404, 'not_found', 'File not present: ' + name)
    data = open(full, 'rb').read()
    h.send(200, data, 'application/octet-stream', {'X-Bz-Content-Sha1': hashlib.sha1(data).hexdigest(),
                                                   'X-Bz-File-Name': urllib.parse.quote(name)})


# ---- Dropbox API v2 -----------------------------------------------------------------------
def dbx_path(p):
    return safe_join(root('dropbox'), p.get('path', ''))


def dbx_meta(full):
    st = os.stat(full)
    rel = '/' + os.path.relpath(full, root('dropbox')).replace(os.sep, '/')
    if os.path.isdir(full):
        return {'.tag': 'folder', 'name': os.path.basename(full), 'path_display': rel, 'path_lower': rel.lower(), 'id': 'id:' + b64id(rel)}
    return {'.tag': 'file', 'name': os.path.basename(full), 'path_display': rel, 'path_lower': rel.lower(), 'id': 'id:' + b64id(rel),
            'size': st.st_size, 'client_modified': iso(st.st_mtime), 'server_modified': iso(st.st_mtime),
            'rev': '%x' % int(st.st_mtime * 1000)}


def dbx_not_found(kind='path'):
    return ApiError(409, {'error_summary': kind + '/not_found/..', 'error': {'.tag': kind, kind: {'.tag': 'not_found'}}})


def dropbox(h):
    h.bearer({'error_summary': 'invalid_access_token/..', 'error': {'.tag': 'invalid_access_token'}})
    route = h.route[len('/2/'):]
    if route == 'files/upload':
        arg = json.loads(h.headers['Dropbox-API-Arg'])
        full = dbx_path(arg)
        if os.path.isdir(full):
            raise ApiError(409, {'error_summary': 'path/conflict/folder/..'})
        os.makedirs(os.path.dirname(full), exist_ok=True)
        with open(full, 'wb') as f:
            f.write(h.body())
        return h.send(200, dbx_meta(full))
    if route.startswith('files/upload_session/'):
        arg = json.loads(h.headers['Dropbox-API-Arg'])
        if route.endswith('/start'):
            up_id = secrets.token_hex(12)
            UPLOADS[up_id] = bytearray(h.body())
            return h.send(200, {'session_id': up_id})
        cursor = arg['cursor']
        data = UPLOADS.get(cursor['session_id'])
        if data is None or len(data) != cursor['offset']:
            raise ApiError(409, {'error_summary': 'lookup_failed/incorrect_offset/..'})
        data += h.body()
        if route.endswith('/append_v2'):
            return h.send(200, 'null')
        UPLOADS.pop(cursor['session_id'])
        full = dbx_path(arg['commit'])
        os.makedirs(os.path.dirname(full), exist_ok=True)
        with open(full, 'wb') as f:
            f.write(bytes(data))
        return h.send(200, dbx_meta(full))
    if route == 'files/download':
        full = dbx_path(json.loads(h.headers['Dropbox-API-Arg']))
        if not os.path.isfile(full):
            raise dbx_not_found()
        return h.send(200, open(full, 'rb').read(), 'application/octet-stream',
                      {'Dropbox-API-Result': json.dumps(dbx_meta(full))})
    p = h.json_body() or {}
    if route == 'users/get_current_account':
        return h.send(200, {'account_id': 'dbid:standin-account', 'email': 'user@example.test',
                            'name': {'display_name': 'Stand-in User', 'given_name': 'Stand-in', 'surname': 'User'}})
    if route == 'users/get_space_usage':
        return h.send(200, {'used': used_bytes(root('dropbox')),
                            'allocation': {'.tag': 'individual', 'allocated': ARGS.quota}})
    if route in ('files/list_folder', 'files/list_folder/continue'):
        full = dbx_path(p) if route == 'files/list_folder' else safe_join(root('dropbox'), unb64id(p['cursor']))
        if not os.path.isdir(full):
            raise dbx_not_found()
        return h.send(200, {'entries': [dbx_meta(os.path.join(full, n)) for n in sorted(os.listdir(full))],
                            'cursor': b64id(os.path.relpath(full, root('dropbox'))), 'has_more': False})
    if route == 'files/get_metadata':
        full = dbx_path(p)
        if not os.path.exists(full):
            raise dbx_not_found()
        return h.send(200, dbx_meta(full))
    if route == 'files/create_folder_v2':
        full = dbx_path(p)
        if os.path.exists(full):
            raise ApiError(409, {'error_summary': 'path/conflict/folder/..'})
        os.makedirs(full)
        return h.send(200, {'metadata': dbx_meta(full)})
    if route == 'files/delete_v2':
        full = dbx_path(p)
        if not os.path.exists(full):
            raise dbx_not_found('path_lookup')
        meta = dbx_meta(full)
        shutil.rmtree(full) if os.path.isdir(full) else os.remove(full)
        return h.send(200, {'metadata': meta})
    raise ApiError(404, {'error_summary': 'unknown route ' + route})


# ---- Dropbox API v1 -----------------------------------------------------------------------
def dbx1_meta(full):
    st = os.stat(full)
    rel = '/' + os.path.relpath(full, root('dropbox')).replace(os.sep, '/')
    return {'path': '/' if rel == '/.' else rel, 'is_dir': os.path.isdir(full), 'bytes': 0 if os.path.isdir(full) else st.st_size,
            'modified': email.utils.formatdate(st.st_mtime, usegmt=True), 'is_deleted': False}


def dropbox_v1(h):
    h.bearer({'error': 'The given OAuth 2 access token doesn\'t exist or has expired.'})
    route = h.route[len('/1/'):]
    if route == 'account/info':
        return h.send(200, {'uid': 1001, 'display_name': 'Stand-in User', 'email': 'user@example.test',
                            'quota_info': {'quota': ARGS.quota, 'normal': used_bytes(root('dropbox')), 'shared': 0}})
    for prefix in ('metadata/auto', 'files/auto', 'files_put/auto'):
        if route.startswith(prefix):
            full = safe_join(root('dropbox'), route[len(prefix):])
            if prefix == 'files_put/auto':
                if os.path.isdir(full):
                    raise ApiError(403, {'error': 'A folder exists at this path'})
                os.makedirs(os.path.dirname(full), exist_ok=True)
                with open(full, 'wb') as f:
                    f.write(h.body())
                return h.send(200, dbx1_meta(full))
            if not os.path.exists(full):
                raise ApiError(404, {'error': 'Path not found'})
            if prefix == 'files/auto':
                return h.send(200, open(full, 'rb').read(), 'application/octet-stream',
                              {'x-dropbox-metadata': json.dumps(dbx1_meta(full))})
            meta = dbx1_meta(full)
            if meta['is_dir'] and h.query.get('list', 'true') != 'false':
                meta['contents'] = [dbx1_meta(os.path.join(full, n)) for n in sorted(os.listdir(full))]
            return h.send(200, meta)
    if route in ('fileops/create_folder', 'fileops/delete'):
        full = safe_join(root('dropbox'), (h.form() or h.query).get('path', ''))
        if route == 'fileops/create_folder':
            if os.path.exists(full):
                raise ApiError(403, {'error': 'A file or folder already exists at this path'})
            os.makedirs(full)
            return h.send(200, dbx1_meta(full))
        if not os.path.exists(full):
            raise ApiError(404, {'error': 'Path not found'})
        meta = dbx1_meta(full)
        shutil.rmtree(full) if os.path.isdir(full) else os.remove(full)
        meta['is_deleted'] = True
        return h.send(200, meta)
    raise ApiError(404, {'error': 'unknown route ' + route})


# ---- Microsoft Graph (OneDrive) -----------------------------------------------------------
def graph_err(status, code, message):
    return ApiError(status, {'error': {'code': code, 'message': message}})


def graph_drive_json(h, drive):
    used = used_bytes(root('graph', drive))
    return {'id': drive, 'name': 'OneDrive' if drive == 'me' else drive, 'driveType': 'personal',
            'owner': {'user': {'displayName': 'Stand-in User'}},
            'quota': {'total': ARGS.quota, 'used': used, 'remaining': max(ARGS.quota - used, 0), 'state': 'normal'}}


def graph_item_json(drive, full):
    st = os.stat(full)
    base = root('graph', drive)
    rel = os.path.relpath(full, base).replace(os.sep, '/')
    rel = '' if rel == '.' else rel
    item = {'id': b64id(rel), 'name': os.path.basename(full) if rel else 'root', 'size': 0 if os.path.isdir(full) else st.st_size,
            'createdDateTime': iso(st.st_ctime), 'lastModifiedDateTime': iso(st.st_mtime),
            'parentReference': {'driveId': drive, 'path': '/drive/root:' + ('/' + os.path.dirname(rel) if os.path.dirname(rel) else '')}}
    if os.path.isdir(full):
        item['folder'] = {'childCount': len(os.listdir(full))}
    else:
        item['file'] = {'mimeType': 'application/octet-stream'}
    return item


def graph(h):
    h.bearer({'error': {'code': 'InvalidAuthenticationToken', 'message': 'Access token is empty or invalid.'}})
    route = h.route[len('/v1.0'):]
    os.makedirs(root('graph', 'me'), exist_ok=True)
    if route == '/me':
        return h.send(200, {'id': 'standin-user', 'displayName': 'Stand-in User', 'userPrincipalName': 'user@example.test',
                            'mail': 'user@example.test'})
    if route == '/me/drives':
        return h.send(200, {'value': [graph_drive_json(h, d) for d in sorted(os.listdir(root('graph')))]})
    if route.startswith('/uploads/'):
        up = UPLOADS.get(route[len('/uploads/'):])
        if up is None:
            raise graph_err(404, 'itemNotFound', 'upload session not found')
        first, last, total = map(int, re.match(r'bytes (\d+)-(\d+)/(\d+)', h.headers['Content-Range']).groups())
        up['data'][first:last + 1] = h.body()
        if last + 1 < total:
            return h.send(202, {'nextExpectedRanges': ['%d-' % (last + 1)]})
        UPLOADS.pop(route[len('/uploads/'):])
        os.makedirs(os.path.dirname(up['full']), exist_ok=True)
        with open(up['full'], 'wb') as f:
            f.write(bytes(up['data']))
        return h.send(201, graph_item_json(up['drive'], up['full']))
    m = re.match(r'^/drives/([^/]+)(?:/root)(?::(.*?):?)?(/children|/content|/createUploadSession)?$', route)
    if not m:
        m = re.match(r'^/drives/([^/]+)$', route)
        if m and os.path.isdir(root('graph', m.group(1))):
            return h.send(200, graph_drive_json(h, m.group(1)))
        raise graph_err(404, 'itemNotFound', 'unknown route ' + route)
    drive, rel, action = m.group(1), (m.group(2) or '').rstrip(':'), m.group(3)
    base = root('graph', drive)
    if not os.path.isdir(base):
        raise graph_err(404, 'itemNotFound', 'drive not found')
    full = safe_join(base, rel)
    if action == '/content' and h.command == 'PUT':
        if os.path.isdir(full):
            raise graph_err(409, 'nameAlreadyExists', 'a folder exists at this path')
        os.makedirs(os.path.dirname(full), exist_ok=True)
        with open(full, 'wb') as f:
            f.write(h.body())
        return h.send(201, graph_item_json(drive, full))
    if action == '/createUploadSession':
        h.body()
        up_id = secrets.token_hex(12)
        UPLOADS[up_id] = {'drive': drive, 'full': full, 'data': bytearray()}
        return h.send(200, {'uploadUrl': h.base_url() + '/v1.0/uploads/' + up_id})
    if action == '/children' and h.command == 'POST':
        p = h.json_body()
        if not os.path.isdir(full):
            raise graph_err(404, 'itemNotFound', 'parent not found')
        new = safe_join(full, p['name'])
        if os.path.exists(new):
            raise graph_err(409, 'nameAlreadyExists', 'an item with this name already exists')
        os.makedirs(new)
        return h.send(201, graph_item_json(drive, new))
    if not os.path.exists(full):
        raise graph_err(404, 'itemNotFound', 'The resource could not be found.')
    if action == '/children':
        if not os.path.isdir(full):
            raise graph_err(400, 'invalidRequest', 'not a folder')
        return h.send(200, {'value': [graph_item_json(drive, os.path.join(full, n)) for n in sorted(os.listdir(full))]})
    if action == '/content':
        return h.send(200, open(full, 'rb').read(), 'application/octet-stream')
    if h.command == 'DELETE':
        shutil.rmtree(full) if os.path.isdir(full) else os.remove(full)
        return h.send(204)
    if h.command == 'PATCH':
        p = h.json_body()
        parent = os.path.dirname(full)
        if 'parentReference' in p:
            parent_path = p['parentReference']['path'].split('root:', 1)[1] if 'root:' in p['parentReference']['path'] else ''
            parent = safe_join(base, parent_path)
        new = safe_join(parent, p.get('name', os.path.basename(full)))
        if os.path.exists(new):
            raise graph_err(409, 'nameAlreadyExists', 'an item with this name already exists')
        os.rename(full, new)
        return h.send(200, graph_item_json(drive, new))
    return h.send(200, graph_item_json(drive, full))


# ---- Google Drive v3 ----------------------------------------------------------------------
FOLDER_MIME = 'application/vnd.google-apps.folder'


def gd_err(status, reason, message):
    return ApiError(status, {'error': {'code': status, 'message': message, 'errors': [{'reason': reason, 'message': message}]}})


def gd_full(file_id):
    try:
        rel = unb64id(file_id)
    except Exception:
        raise gd_err(404, 'notFound', 'File not found: ' + file_id)
    full = safe_join(root('google'), rel)
    if not os.path.exists(full):
        raise gd_err(404, 'notFound', 'File not found: ' + file_id)
    return full


def gd_json(full):
    st = os.stat(full)
    rel = os.path.relpath(full, root('google')).replace(os.sep, '/')
    rel = '' if rel == '.' else rel
    item = {'kind': 'drive#file', 'id': b64id(rel), 'name': os.path.basename(full) if rel else 'My Drive',
            'mimeType': FOLDER_MIME if os.path.isdir(full) else 'application/octet-stream',
            'parents': [b64id(os.path.dirname(rel))] if rel else [], 'trashed': False,
            'createdTime': iso(st.st_ctime), 'modifiedTime': iso(st.st_mtime)}
    if not os.path.isdir(full):
        item['size'] = str(st.st_size)
    return item


def gd_matches(item, q):
    """Evaluates the "and"-joined query clauses the client sends."""
    for clause in re.split(r'\s+and\s+', q.strip()) if q.strip() else []:
        clause = clause.strip()
        m = re.match(r"^'(.*)' in parents$", clause)
        if m:
            if m.group(1) not in item['parents'] and not (m.group(1) == 'root' and item['parents'] == ['root']):
                return False
            continue
        m = re.match(r"^trashed\s*=\s*(true|false)$", clause)
        if m:
            if item['trashed'] != (m.group(1) == 'true'):
                return False
            continue
        m = re.match(r"^mimeType\s*(!?=)\s*'(.*)'$", clause)
        if m:
            if (item['mimeType'] == m.group(2)) != (m.group(1) == '='):
                return False
            continue
        m = re.match(r"^(?:name|title)\s+contains\s+'((?:[^'\\]|\\.)*)'$", clause)
        if m:
            if re.sub(r'\\(.)', r'\1', m.group(1)).lower() not in item['name'].lower():
                return False
            continue
        raise gd_err(400, 'invalid', 'Invalid Value: ' + clause)
    return True


def gd_create(meta, data):
    parent = gd_full((meta.get('parents') or ['root'])[0])
    full = safe_join(parent, meta['name'])
    if meta.get('mimeType') == FOLDER_MIME:
        os.makedirs(full, exist_ok=True)
    else:
        with open(full, 'wb') as f:
            f.write(data or b'')
    return full


def google(h):
    h.bearer({'error': {'code': 401, 'message': 'Request had invalid authentication credentials.',
                        'errors': [{'reason': 'authError', 'message': 'Invalid Credentials'}], 'status': 'UNAUTHENTICATED'}})
    os.makedirs(root('google'), exist_ok=True)
    route = h.route
    if route.startswith('/upload/drive/v3/files'):
        if h.query.get('upload_id'):
            up = UPLOADS.get(h.query['upload_id'])
            if up is None:
                raise gd_err(404, 'notFound', 'upload session not found')
            data = up.setdefault('data', b'') + h.body()
            rng = re.match(r'bytes (\d+)-(\d+)/(\d+|\*)', h.headers.get('Content-Range', ''))
            if rng and (rng.group(3) == '*' or int(rng.group(2)) + 1 < int(rng.group(3))):
                up['data'] = data
                return h.send(308, '', 'text/plain', {'Range': 'bytes=0-%d' % (len(data) - 1)})
            UPLOADS.pop(h.query['upload_id'])
            full = gd_full(up['id']) if up['id'] else gd_create(up['meta'], data)
            with open(full, 'wb') as f:
                f.write(data)
            return h.send(200, gd_json(full))
        meta = h.json_body()
        file_id = route[len('/upload/drive/v3/files'):].strip('/')
        if file_id:
            gd_full(file_id)
        up_id = secrets.token_hex(12)
        UPLOADS[up_id] = {'id': file_id, 'meta': meta}
        return h.send(200, '', 'application/json', {'Location': h.base_url() + route + '?uploadType=resumable&upload_id=' + up_id})
    route = route[len('/drive/v3/'):]
    if route == 'about':
        used = used_bytes(root('google'))
        return h.send(200, {'user': {'displayName': 'Stand-in User', 'emailAddress': 'user@example.test'},
                            'storageQuota': {'limit': str(ARGS.quota), 'usage': str(used)}})
    if route == 'files' and h.command == 'GET':
        items = []
        for dirpath, dirs, files in os.walk(root('google')):
            for n in sorted(dirs + files):
                item = gd_json(os.path.join(dirpath, n))
                if gd_matches(item, h.query.get('q', '')):
                    items.append(item)
        size = int(h.query.get('pageSize') or 100)
        start = int(h.query.get('pageToken') or 0)
        reply = {'kind': 'drive#fileList', 'files': items[start:start + size]}
        if start + size < len(items):
            reply['nextPageToken'] = str(start + size)
        return h.send(200, reply)
    if route == 'files' and h.command == 'POST':
        return h.send(200, gd_json(gd_create(h.json_body(), b'')))
    m = re.match(r'^files/([^/]+)(/copy)?$', route)
    if not m:
        raise gd_err(404, 'notFound', 'unknown route ' + route)
    full = gd_full(m.group(1))
    if m.group(2):
        meta = h.json_body()
        dest = safe_join(gd_full((meta.get('parents') or gd_json(full)['parents'])[0]), meta.get('name') or os.path.basename(full))
        shutil.copyfile(full, dest)
        return h.send(200, gd_json(dest))
    if h.command == 'DELETE':
        shutil.rmtree(full) if os.path.isdir(full) else os.remove(full)
        return h.send(204)
    if h.command == 'PATCH':
        meta = h.json_body()
        parent = gd_full(h.query['addParents']) if h.query.get('addParents') else os.path.dirname(full)
        new = safe_join(parent, meta.get('name') or os.path.basename(full))
        if new != full:
            os.rename(full, new)
        return h.send(200, gd_json(new))
    if h.query.get('alt') == 'media':
        data = open(full, 'rb').read()
        rng = re.match(r'bytes=(\d+)-(\d*)', h.headers.get('Range', ''))
        if rng:
            first = int(rng.group(1))
            last = min(int(rng.group(2)) if rng.group(2) else len(data) - 1, len(data) - 1)
            return h.send(206, data[first:last + 1], 'application/octet-stream',
                          {'Content-Range': 'bytes %d-%d/%d' % (first, last, len(data))})
        return h.send(200, data, 'application/octet-stream')
    return h.send(200, gd_json(full))


ROUTES = [
    ('/oauth2/authorize', signin_authorize),                # Dropbox
    ('/oauth2/token', signin_token),
    ('/1/oauth2/authorize', signin_authorize),              # Dropbox v1
    ('/1/oauth2/token', signin_token),
    ('/common/oauth2/v2.0/authorize', signin_authorize),    # Microsoft
    ('/common/oauth2/v2.0/token', signin_token),
    ('/o/oauth2/v2/auth', signin_authorize),                # Google
    ('/token', signin_token),
    ('/b2api/v1/', b2),
    ('/file/', b2_download),
    ('/2/', dropbox),
    ('/1/', dropbox_v1),
    ('/v1.0/', graph),
    ('/upload/drive/v3/', google),
    ('/drive/v3/', google),
]


def main():
    global ARGS
    parser = argparse.ArgumentParser(description='Stand-in for B2, Dropbox, MS Graph and Google Drive')
    parser.add_argument('--port', type=int, default=8790)
    parser.add_argument('--data', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data'))
    parser.add_argument('--quota', type=int, default=10 * 1024 ** 3, help='total space per service in bytes')
    parser.add_argument('--b2-key', default='standin-key', help='the application key B2 sign-in accepts')
    parser.add_argument('--b2-bucket', default='tortalix', help='bucket created at start')
    parser.add_argument('--verbose', action='store_true')
    ARGS = parser.parse_args()
    ARGS.data = os.path.abspath(ARGS.data)
    for sub in ('dropbox', 'google', os.path.join('graph', 'me'), os.path.join('b2', ARGS.b2_bucket)):
        os.makedirs(root(sub), exist_ok=True)
    server = ThreadingHTTPServer(('127.0.0.1', ARGS.port), Handler)
    print('cloud stand-in on http://127.0.0.1:%d, files in %s' % (ARGS.port, ARGS.data), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
